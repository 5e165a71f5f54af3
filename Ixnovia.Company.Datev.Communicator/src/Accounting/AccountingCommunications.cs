namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    using System;
    using System.Collections.Generic;
    using RestSharp;
    using RestSharp.Deserializers;

    /// <summary>
    /// Class for periodic time period specifications by days and the month from which they apply
    /// </summary>
    public class DueDate
    {
        /// <summary>
        /// name of the day of the month
        /// </summary>
        [DeserializeAs(Name = "DayOfMonth")]
        public Int32 DayOfMonth { get; set; }

        /// <summary>
        /// displayed month
        /// </summary>
        [DeserializeAs(Name = "related_month")]
        public string RelatedMonth { get; set; } = "";
    }

    /// <summary>
    /// Class for time period specifications by days
    /// </summary>
    public class DueDays
    {
        /// <summary>
        /// Deadline for cash discount, first stage
        /// </summary>
        [DeserializeAs(Name = "cash_discount1_days")]
        public Int32 CashDiscount1Days { get; set; }

        /// <summary>
        /// Deadline for cash discount, second level
        /// </summary>
        [DeserializeAs(Name = "cash_discount2_days")]
        public Int32 CashDiscount2Days { get; set; }

        /// <summary>
        /// Period in days for the deadline
        /// </summary>
        [DeserializeAs(Name = "due_in_days")]
        public Int32 DueInDays { get; set; }
    }

    /// <summary>
    /// Class for periodic time period specifications by months, days and month from which they apply
    /// </summary>
    public class DueAsPeriod
    {
        /// <summary>
        /// First regularly recurring period
        /// </summary>
        [DeserializeAs(Name = "period1")]
        public Period Period1 { get; set; }

        /// <summary>
        /// Second regularly recurring period
        /// </summary>
        [DeserializeAs(Name = "period2")]
        public Period Period2 { get; set; }

        /// <summary>
        /// Third regularly recurring period
        /// </summary>
        [DeserializeAs(Name = "period3")]
        public Period Period3 {get;set;}
    }

    public class IndividualField
    {
        /// <summary>
        /// Free content
        /// </summary>
        [DeserializeAs(Name = "content")]
        public string Content { get; set; } = "";

        /// <summary>
        /// Position number for individual field
        /// </summary>
        [DeserializeAs(Name = "position")]
        public Int32 Position { get; set; }
    }

    public class NaturalPerson
    {
        /// <summary>
        /// Academic title of the natural person
        /// </summary>
        [DeserializeAs(Name = "degree")]
        public string Degree { get; internal set; } = "";

        /// <summary>
        /// Name of the natural person. Optional details for business partners with natural person and legal entity
        /// </summary>
        [DeserializeAs(Name = "firstname")]
        public string FirstName { get; set; } = "";

        /// <summary>
        /// Optional instructions for use in letters
        /// </summary>
        [DeserializeAs(Name = "name_prefix")]
        public string NamePrefix { get; set; } = "";

        /// <summary>
        /// Last name | Surname | Family name natural person
        /// </summary>
        [DeserializeAs(Name = "surname")]
        public string Surname { get; set; } = "";

        /// <summary>
        /// title of nobility of the natural person
        /// </summary>
        [DeserializeAs(Name = "title_of_nobility")]
        public string TitleOfNobility { get; set; } = "";
    }

    public class LegalPerson
    {
        /// <summary>
        /// Legal person's business purpose if relevant. Only for businesspartner with legal person
        /// </summary>
        [DeserializeAs(Name = "enterprise_purpose")]
        public string EnterprisePurpose { get; set; } = "";

        /// <summary>
        /// Name of the legal person. Only for businesspartner with legal person.
        /// </summary>
        [DeserializeAs(Name = "legal_name")]
        public string LegalName { get; set; } = "";
    }

    /// <summary>
    /// Repräsentiert einen offenen Posten aus der Finanzbuchhaltung
    /// </summary>
    public class AccountsPayable
    {
        /// <summary>
        /// reference to and from another accounting system
        /// </summary>
        [DeserializeAs(Name = "id")]
        public string Id { get; set; } = "";

        /// <summary>
        /// account of the debit side of the entry
        /// </summary>
        [DeserializeAs(Name = "account_number")]
        public Int32 AccountNumber { get; set; }

        /// <summary>
        /// value of a debit account
        /// </summary>
        [DeserializeAs(Name = "amount_debit")]
        public decimal AmountDebit { get; set; }

        /// <summary>
        /// value of a credit account
        /// </summary>
        [DeserializeAs(Name = "amount_credit")]
        public decimal AmountCredit { get; set; }

        /// <summary>
        /// value of a debit data record
        /// </summary>
        [DeserializeAs(Name = "amount_entered")]
        public decimal AmountEntered { get; set; }

        /// <summary>
        /// Partial or full year
        /// belongs to the Datev format "write"
        /// </summary>
        [DeserializeAs(Name = "assessment_year")]
        public Int32 AssessmentYear { get; set; }

        /// <summary>
        /// Optional position for the arrangement of the banks of the business partner account in the forms for payment transactions
        /// </summary>
        [DeserializeAs(Name = "business_partner_bank_position")]
        public Int32 BusinessPartnerBankPosition { get; set; }

        /// <summary>
        /// Special entry type
        /// belongs to the Datev format "write"
        /// </summary>
        [DeserializeAs(Name = "circumstance_type")]
        public Int32 CircumstanceType { get; set; }

        /// <summary>
        /// Optional position for the arrangement of banks in forms for payment transactions
        /// </summary>
        [DeserializeAs(Name = "client_bank_position")]
        public Int32 ClientBankPosition { get; set; }

        /// <summary>
        /// account of the credit side of the entry
        /// </summary>
        [DeserializeAs(Name = "contra_account_number")]
        public Int32 ContraAccountNumber { get; set; }

        /// <summary>
        /// Term of payment for the criteria "due date by days"
        /// </summary>
        [DeserializeAs(Name = "due_days")]
        public Int32 DueDays { get; set; }

        /// <summary>
        /// exchange rate
        /// belongs to the Datev format "currency"
        /// </summary>
        [DeserializeAs(Name = "exchange_rate")]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Reminder lock
        /// belongs to the Datev format "PO box"
        /// </summary>
        [DeserializeAs(Name = "has_dunning_block")]
        public bool HasDunningBlock { get; set; }

        /// <summary>
        /// Interest lock
        /// belongs to the Datev format "PO box"
        /// </summary>
        [DeserializeAs(Name = "has_interest_block")]
        public bool HasInterestBlock { get; set; }

        /// <summary>
        /// true if this open item has already been cleared.
        /// </summary>
        [DeserializeAs(Name = "is_cleared")]
        public bool IsCleared { get; set; }

        /// <summary>
        /// Information on whether an evaluation band "redundancy" is displayed
        /// belongs to the Datev extf format
        /// </summary>
        [DeserializeAs(Name = "is_condensed")]
        public bool IsCondensed { get; set; }

        /// <summary>
        /// quantity for cost accounting relevant movements
        /// </summary>
        [DeserializeAs(Name = "kost_quantity")]
        public decimal KostQuantity { get; set; }

        /// <summary>
        /// open balance of item
        /// </summary>
        [DeserializeAs(Name = "open_balance_of_item")]
        public decimal OpenBalanceOfItem { get; set; }

        /// <summary>
        /// consecutive number within the assessment period into which the record should be written. In the Datev "write" format, this was the scan line (001).
        /// </summary>
        [DeserializeAs(Name = "posting_record_number")]
        public Int32 PostingRecordNumber { get; set; }

        /// <summary>
        /// In the Datev "Write" format, this field serves to provide data for the tax area.
        /// </summary>
        [DeserializeAs(Name = "tax_rate")]
        public decimal TaxRate { get; set; }

        /// <summary>
        /// Unique term of payment at Datev
        /// </summary>
        [DeserializeAs(Name = "term_of_payment_id")]
        public Int32 TermOfPaymentId { get; set; }

        /// <summary>
        /// Reference to and from another accounting system.
        /// </summary>
        [DeserializeAs(Name = "accounting_sequence_id")]
        public string AccountingSequenceId { get; set; } = "";

        /// <summary>
        /// day, month (and maybe year) of the scheduled due date
        /// </summary>
        [DeserializeAs(Name = "assigned_due_date")]
        public DateTime AssignedDueDate { get; set; } = new DateTime();

        /// <summary>
        /// CurrencyCode
        /// </summary>
        [DeserializeAs(Name = "currency_code")]
        public string CurrencyCode { get; set; } = "";

        /// <summary>
        /// end of valuta
        /// </summary>
        [DeserializeAs(Name = "date")]
        public DateTime Date { get; set; } = new DateTime();

        /// <summary>
        /// debit or credit identifier
        /// </summary>
        [DeserializeAs(Name = "debit_credit_identifier")]
        public string DebitCreditIdentifier { get; set; } = "";

        /// <summary>
        /// archiving key for search functions
        /// </summary>
        [DeserializeAs(Name = "document_field1")]
        public string DocumentField1 { get; set; } = "";

        /// <summary>
        /// additional archiving key for search functions
        /// </summary>
        [DeserializeAs(Name = "document_field2")]
        public string DocumentField2 { get; set; } = "";

        /// <summary>
        /// link to an accounting document, e.g. invoice
        /// </summary>
        [DeserializeAs(Name = "document_link")]
        public string DocumentLink { get; set; } = "";

        /// <summary>
        /// due date or due date of the open item
        /// </summary>
        [DeserializeAs(Name = "due_date")]
        public DateTime DueDate { get; set; } = new DateTime();

        /// <summary>
        /// Type of evidence like Invoices, Coupons, Gift Certificates
        /// belongs to the Datev format "write"
        /// </summary>
        [DeserializeAs(Name = "evidence_type")]
        public string EvidenceType { get; set; } = "";

        /// <summary>
        /// cost center of the posting
        /// </summary>
        [DeserializeAs(Name = "kost1_cost_center_id")]
        public string Kost1CostCenterId { get; set; } = "";

        /// <summary>
        /// cost unit of the posting
        /// </summary>
        [DeserializeAs(Name = "kost2_cost_center_id")]
        public string Kost2CostCenterId { get; set; } = "";

        /// <summary>
        /// Information on whether a business case is an open item with a difference of cents
        /// </summary>
        [DeserializeAs(Name = "minor_difference")]
        public string MinorDifference { get; set; } = "";

        /// <summary>
        /// indicator if the entry is open and closed
        /// </summary>
        [DeserializeAs(Name = "open_item_indicator")]
        public string OpenItemIndicator { get; set; } = "";

        /// <summary>
        /// number of the open item that needs to be cleared later
        /// </summary>
        [DeserializeAs(Name = "open_item_number")]
        public string OpenItemNumber { get; set; } = "";

        /// <summary>
        /// Indicator for invoice payment
        /// belongs to the Datev format "Write"
        /// </summary>
        [DeserializeAs(Name = "payment_inidicator")]
        public string PaymentIndicator { get; set; } = "";

        /// <summary>
        /// identifies the payment method to be used to clear the open items
        /// </summary>
        [DeserializeAs(Name = "payment_method_type")]
        public string PaymentMethodType { get; set; } = "";

        /// <summary>
        /// opening text of the posting record
        /// </summary>
        [DeserializeAs(Name = "posting_description")]
        public string PostingDescription { get; set; } = "";

        /// <summary>
        /// Identifies receivable accounts by type, e.g. customer, supplier, banks
        /// </summary>
        [DeserializeAs(Name = "receivables_type_id")]
        public string ReceivablesTypeId { get; set; } = "";

        /// <summary>
        /// Bank reference using the SEPA Direct Debit format
        /// belongs to the Datev "write" format and the SEPA indicators
        /// </summary>
        [DeserializeAs(Name = "sepa_mandate_reference")]
        public string SepaMandateReference { get; set; } = "";

        /// <summary>
        /// Expiry date of a temporary dunning block. If an entry has been made in the same document after the specified expiry date, the dunning lock is no longer applied.
        /// </summary>
        [DeserializeAs(Name = "temp_dunning_block")]
        public DateTime TempDunningBlock { get; set; } = new DateTime();

        /// <summary>
        /// Individual addressee and address in the address directory. Unique identifier of the accounting sequence at Datev
        /// belongs to the Datev format according to DUA
        /// </summary>
        [DeserializeAs(Name = "various_address_id")]
        public string VariousAddressId { get; set; } = "";

    }

    public class Communicator
    {
        /// <summary>
        /// In dieser Datei sind alle benötigten Funktionen und Definitionen für die Datev Accounting API enthalten. 
        /// 
        /// Für die Darstellung der, der Finanzbuchaltung zugeordneten, offenen Posten und Informationen zu Debitoren bzw. Kreditoren,
        /// werden zusätzliche Methoden verwendet.
        /// 
        /// Es wurde eine gemeinsamne Struktur des Datev-APIs verwendet, welche mittels Template auf zwei Typen angewandt werden.
        /// 
        /// Den Darstellungen der offenen Posten, der Debitoren bzw. Kreditoren und des Buchungsstoffs, muss ein Fißkal-Jahr zugeordnet werden.
        /// Das API hat nur begrienzte Möglichkeiten das zugehörige Businisjahr abzubilden, weshalb es erforderlich ist, dass dies ein Parameter ist.
        /// 
        /// </summary>

        private const string ACCOUNTINGBASEURL = "accounting/v1";
        private Ixnovia.Company.Datev.Communicator.Communicator _communicator;
        private int _PageSize;

        #region Initialization

        internal Communicator(Ixnovia.Company.Datev.Communicator.Communicator communicator)
        {
            _communicator = communicator;
            _PageSize = 900;
        }

        #endregion

        #region Support-Functions

        public int PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                if (value < 25 || value > 1000)
                {
                    throw new System.ApplicationException(string.Format(Properties.Resources.errPageSize, "API-Daten", "25", "1000"));
                }
                else
                {
                    _PageSize = value;
                }
            }
        }
        /// <summary>
        /// Transformation einer technischen Kontonummer in eine echte unter Berücksichtigung von Anzahl der vorhandenen Technik-Kontonummer-Stellen
        /// </summary>
        /// <param name="apiAccountNo">Kontonummer, die von DATEV von API als techniche Kontonummer zurückgegeben wird</param>
        /// <param name="impersonalAccountsLength">Anzahl der stellen, die als technische Konton-Nummer verwendet werden</param>
        /// <returns></returns>
        public Int32 GetRealAccountNo(Int32 apiAccountNo, int impersonalAccountsLength)
        {
            string s = apiAccountNo.ToString().Trim();
            int newlength = s.Length - (8 - impersonalAccountsLength);
            return System.Convert.ToInt32(s.Substring(0, newlength));
        }
        /// <summary>
        /// Transformation einer Realen Konntonummer in eine technische mit 8 Stellen uner Berücksichtigung der Anzah der vorhandenen technischen Zahlenstellen.
        /// </summary>
        /// <param name="realAccountNo">Normale Kontonummer, wie sie am Konto zu erkennen ist.</param>
        /// <param name="impersonalAccountsLength">Anzahl der stellen, die als technische Konton-Nummer verwendet werden</param>
        /// <returns></returns>
        public Int32 GetTechnicalAccountNo(Int32 realAccountNo, int impersonalAccountsLength)
        {
            string s = realAccountNo.ToString().Trim();
            int zeros = 8 - impersonalAccountsLength;
            for (int i = 0; i < zeros; i++)
            {
                s += "0";
            }
            return System.Convert.ToInt32(s);

        }

        #endregion

        #region Accouting Clients and Fiscal Years

        /// <summary>
        /// Abfrage der, für den User zugänglichen, Buchhaltungsfirmen
        /// </summary>
        /// <returns></returns>
        public List<AccountingClient> GetAccountingClients()
        {
            string apiGetCall = "accounting/v1/clients";
            return RetrieveDatevObjectList<AccountingClient>(apiGetCall, null, "", Properties.Resources.infoRetrievingClientsFromDatevRewe, PageSize);
        }

        /// <summary>
        /// Abfrage der zur Verfügung stehenden Wirtschaftsjahre
        /// </summary>
        /// <param name="clientID">ID der Mandanten, wie Sie im AccountingClient-Element retourniert wird.</param>
        /// <returns></returns>
        public List<FiscalYear> GetFiscalYears(string clientID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/clients/" + clientID + "/fiscal-years/";
            return RetrieveDatevObjectList<FiscalYear>(apiGetCall, null, "", Properties.Resources.infoRetrievingClientFiscalYears, PageSize);
        }

        /// <summary>
        /// Retrieves a list of Commitments followed by Purchases
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the commitments are to be evaluated.</param>
        /// <param name="accountFrom">From (as an integer) creditors account number (or 0).</param>
        /// <param name="accountTo">To (as an integer) creditors account number (or 0).</param>
        /// <param name="condense">Options for consolidation by Month, Week, Day.</param>
        /// <param name="only_cleared">False: All liabilities, true: only liabilities that have already been implemented</param>
        /// <returns>Gibt den Kreditor zurück</returns>
        public List<AccountsPayable> GetAccountsPayable(string clientID, string fiscalYearID, int accountFrom, int accountTo, bool condense, bool onlyCleared)
        {
            return GetOpenItems<AccountsPayable>(clientID, fiscalYearID, accountFrom, accountTo, condense, onlyCleared, Properties.Resources.infoRetrievingAccountsPayable);
        }

        /// <summary>
        /// Retrieves a list of Accounts Receivable followed by Customer
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the accounts receivable are to be evaluated.</param>
        /// <returns></returns>
        public List<AccountsReceivable> GetAccountsReceivable(string clientID, string fiscalYearID, int accountFrom, int accountTo, bool condense, bool onlyCleared)
        {
            return GetOpenItems<AccountsReceivable>(clientID, fiscalYearID, accountFrom, accountTo, condense, onlyCleared, Properties.Resources.infoRetrievingAccountsReceivable);
        }

        #endregion

        #region Finanzbuchhaltung

        /// <summary>
        /// Retrieves a list of results for a financial ledger account history by accounting client (Mandant) and fiscal year (Wirtschaftsjahr)
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client (Mandant)</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the accounts receivable are to be evaluated.</param>
        /// <returns></returns>
        public List<GeneralLedgerAccount> GetLedgerAccounts(string clientID, string fiscalYearID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID +
                "/general-ledger-accounts/";
            return RetrieveDatevObjectList<GeneralLedgerAccount>(apiGetCall, null, "", Properties.Resources.infoRetrievingLedgerAccounts, PageSize);
        }

        #endregion

        #region Debitors

        /// <summary>
        /// Retrieves a list of Debitors.
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the debitors are to be evaluated.</param>
        /// <param name="referenceDate">The validity of the give debitor</param>
        /// <param name="lastModificationDate">All modifications after this date are required</param>
        /// <param name="expandAll">Expand all sub structures into returned data</param>
        /// <returns>Gibt eine Liste mit Debitoren zurück</returns>
        public List<Debitor> GetDebitors(string clientID, string fiscalYearID, DateTime referenceDate, DateTime lastModificationDate, bool expandAll)
        {
            return GetBusinessPartners<Debitor>(clientID, fiscalYearID, referenceDate, lastModificationDate, 0, 0, expandAll, Properties.Resources.infoRetrievingDebtorAccounts);
        }

        public List<Debitor> GetDebitors(string clientID, string fiscalYearID, DateTime referenceDate, DateTime lastModificationDate, Int32 accountFrom, Int32 accountTo, bool expandAll)
        {
            return GetBusinessPartners<Debitor>(clientID, fiscalYearID, referenceDate, lastModificationDate, accountFrom, accountTo, expandAll, Properties.Resources.infoRetrievingDebtorAccounts);
        }
        /// <summary>
        /// Retrieves a list of Creditors.
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the creditors are to be evaluated.</param>
        /// <param name="referenceDate">The validity of the give creditor</param>
        /// <param name="lastModificationDate">All modifications after this date are required</param>
        /// <param name="expandAll">Expand all sub structures into returned data</param>
        /// <returns>Gibt eine Liste mit Creditoren zurück</returns>
        public List<Creditor> GetCreditors(string clientID, string fiscalYearID, DateTime referenceDate, DateTime lastModificationDate, bool expandAll)
        {
            return GetBusinessPartners<Creditor>(clientID, fiscalYearID, referenceDate, lastModificationDate, 0, 0, expandAll, Properties.Resources.infoRetrievingCreditorAccounts);
        }
        public List<Creditor> GetCreditors(string clientID, string fiscalYearID, DateTime referenceDate, DateTime lastModificationDate, Int32 accountFrom, Int32 accountTo, bool expandAll)
        {
            return GetBusinessPartners<Creditor>(clientID, fiscalYearID, referenceDate, lastModificationDate, accountFrom, accountTo, expandAll, Properties.Resources.infoRetrievingCreditorAccounts);
        }
        #endregion

        #region CostSystems and CostCenters

        /// <summary>
        /// Returns a list of available Cost Systems. A Cost system must be assigned to a fiscal-year, but can be assigned to several accounting clients.
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client (Mandant)</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the accounts receivable are to be evaluated.</param>
        /// <returns></returns>
        public List<CostSystem> GetCostSystems(string clientID, string fiscalYearID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID +
                "/cost-systems/";
            return RetrieveDatevObjectList<CostSystem>(apiGetCall, null, "", Properties.Resources.infoRetrievingCostSystems, PageSize);
        }
        /// <summary>
        /// Returns a list of available Cost Centers within a given cost system.
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client (Mandant)</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the accounts receivable are to be evaluated.</param>
        /// <param name="cost_system_id">The Idenfiniter (=uuid) of the cost system</param>
        /// <returns></returns>
        public List<CostCenter> GetCostCenters(string clientID, string fiscalYearID, string costSystemID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID +
                "/cost-systems/" + costSystemID + "/cost-centers";
            return RetrieveDatevObjectList<CostCenter>(apiGetCall, null, "", Properties.Resources.infoRetrievingCostSystems, PageSize);
        }

        #endregion

        #region Accounting Sequence

        public List<AccountingTransactionKey> GetAccountingTransactionKeys(string clientID, string fiscalYearID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID + "/accounting-transaction-keys/";
            return RetrieveDatevObjectList<AccountingTransactionKey>(apiGetCall, null, "", Properties.Resources.infoRetrievingAccountTransactionKeys, PageSize);
        }

        public List<TermOfPayment> GetTermOfPayments(string clientID, string fiscalYearID)
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID + "/terms-of-payment/";
            return RetrieveDatevObjectList<TermOfPayment>(apiGetCall, null, "", Properties.Resources.infoRetrievingTermsOfPayment, PageSize);
        }

        public void PostAccountingSequence(string clientID, string fiscalYearID, AccountingSequence accountingSequence)
        {
            string apiPostCall = ACCOUNTINGBASEURL+"/Clients/" + clientID + "/fiscal-years/" + fiscalYearID + "/accounting-sequences/";
            SendDatevObject(apiPostCall, "Senden Anfang", "Senden", accountingSequence);
        }
        #endregion

        #region Support-Functions

        /// <summary>
        /// Returns the filter with an additional condition.
        /// </summary>
        /// <param name="filter">Current Filter without "$filter" prefix</param>
        /// <param name="condition">FIlterconditon to be added</param>
        /// <returns>Updated filter condition</returns>
        private string AddFilterConditionToAPIFilter(string filter, string condition)
        {
            if (filter.Length > 0)
            {
                filter += " and ";
            }
            filter += condition;
            return filter;
        }

        /// <summary>
        /// Retrieves a list of Commitments followed by Purchases
        /// </summary>
        /// <param name="client_id">The uuid of the assigned accounting client</param>
        /// <param name="fiscal_year_id">The Idenfitier (=uuid) of the fiscal year, for which the commitments are to be evaluated.</param>
        /// <param name="accountFrom">From (as an integer) creditors account number (or 0).</param>
        /// <param name="accountTo">To (as an integer) creditors account number (or 0).</param>
        /// <param name="condense">Options for consolidation by Month, Week, Day.</param>
        /// <param name="only_cleared">False: All liabilities, true: only liabilities that have already been implemented</param>
        /// <returns>Gibt den Kreditor zurück</returns>
        private List<T> GetOpenItems<T>(string clientID, string fiscalYearID, int accountFrom, int accountTo, bool condense, bool onlyCleared, string processProgressMessage) where T : new()
        {
            string apiGetCall = ACCOUNTINGBASEURL + "/clients/" + clientID + "/fiscal-years/" + fiscalYearID;

            bool validType = false;
            if (typeof(T) == typeof(AccountsReceivable))
            {
                apiGetCall += "/accounts-receivable";
                validType = true;
            }
            if (typeof(T) == typeof(AccountsPayable))
            {
                apiGetCall += "/accounts-payable";
                validType = true;
            }
            if (validType == false)
            {
                throw new System.ApplicationException("GetOpenItems can only be used with the AccountsReceivable or AccountsPayle-Type");
            }
            Int32 pageSize = _PageSize;
            if (condense == true)
            {
                apiGetCall += "/condense";
                pageSize = 0;
            }
            List<KeyValuePair<string, string>> queryParams = new List<KeyValuePair<string, string>>();
            //Filter:
            string filter = "";
            if (accountFrom > 0)
            {
                filter = AddFilterConditionToAPIFilter(filter, "account_number ge " + accountFrom.ToString());
            }
            if (accountTo > 0)
            {
                filter = AddFilterConditionToAPIFilter(filter, "account_number le " + accountTo.ToString());
            }
            if (onlyCleared == true)
            {
                filter = AddFilterConditionToAPIFilter(filter, "is_cleared eq true");
            }
            if (filter != "")
            {
                queryParams.Add(new KeyValuePair<string, string>("filter", filter));
            }

            return RetrieveDatevObjectList<T>(apiGetCall, queryParams, "", processProgressMessage, pageSize);
        }


        private List<T> GetBusinessPartners<T>(string clientID, string fiscalYearID, DateTime referenceDate, DateTime lastModificationDate, Int32 accountFrom, Int32 accountTo, bool expandAll, string processProgressMessage) where T: new()
        {
            string apiGetCall = ACCOUNTINGBASEURL+"/clients/" + clientID + "/fiscal-years/" + fiscalYearID;
            DateTime minDate = new DateTime(2010, 1, 1);
            bool validType = false;
            if (typeof(T) == typeof(Debitor))
            {
                apiGetCall += "/debitors";
                validType = true;
            }
            if (typeof(T) == typeof(Creditor))
            {
                apiGetCall += "/creditors";
                validType = true;
            }
            if (validType == false)
            {
                throw new System.ApplicationException("GetOpenItems can only be used with the Debitors or Creditors");
            }


            List<KeyValuePair<string, string>> queryParams = new List<KeyValuePair<string, string>>();
            //Filter:
            string filter = "";
            if (accountFrom > 0)
            {
                filter = AddFilterConditionToAPIFilter(filter, "account_number ge " + accountFrom.ToString());
            }
            if (accountTo > 0)
            {
                filter = AddFilterConditionToAPIFilter(filter, "account_number le " + accountTo.ToString());
            }

            if (lastModificationDate > minDate)
            {
                if (filter != "")
                {
                    filter += " and ";
                }
                filter += "date_last_modification ge " + lastModificationDate.ToString("yyyy-MM-dd");
            }
            if (filter != "")
            {
                queryParams.Add(new KeyValuePair<string, string>("filter", filter));
            }
            if (expandAll)
            {
                queryParams.Add(new KeyValuePair<string, string>("expand", "all"));
            }
            if (referenceDate > minDate)
            {
                queryParams.Add(new KeyValuePair<string, string>("reference-date", referenceDate.ToString("yyyy-MM-dd")));
            }

            return RetrieveDatevObjectList<T>(apiGetCall, queryParams, "", processProgressMessage, PageSize);
        }

        /// <summary>
        /// Allgemeine Router-Funktion daür, dass Abfragen für Objekte vom Typ "List<DatevObject>" von der API mit der gewünschten Progress bzw. MessageBox-Ausgabe abgewickelt werden.
        /// </summary>
        /// <typeparam name="T"> generische Datev-Objekt-Typ</typeparam>
        /// <param name="apiGetCall">API-Get-Aufruf im RelativeURL-Format. $FILTER-Klausel sind zu vermeidenm (-> GetObjectFromAPIWithFilter)</param>
        /// <param name="initMessage">Messagefrie nach ProgressBar Init()</param>
        /// <param name="progressMessage">Messagetext für die Progressbar</param>
        /// <returns></returns>
        private List<T> RetrieveDatevObjectList<T>(string apiGetCall, List<KeyValuePair<string, string>> queryParams, string processInitMessage, 
                                                   string processProgressMessage, Int32 pageSize) where T : new()
        {
            List<T> result = null;
            try
            {
                _communicator.OnProcessInit(0, 2, "");
                _communicator.OnProcessProgress(1, processInitMessage);
                result = _communicator.ApiGet<T>(1, processProgressMessage, apiGetCall, queryParams, pageSize);
                _communicator.OnProcessProgress(2, "");

                _communicator.OnProcessComplete();

            }
            catch
            {
                _communicator.OnProcessFailed();
                throw;
            }
            return result;
        }

        /// <summary>
        /// Generische Funktion für den Aufruf von DatevAccounting-Funktionen für das Einstellen von Datensätzen
        /// </summary>
        /// <param name="apiGetCall">ApiPost-Call: Zielfunktion.</param>
        /// <param name="processInitMessage">Meldung für die Fortschrittsanzeige beim Aufruf der Funktion</param>
        /// <param name="progressMessage">Meldung für die Fortschrittsanzeige, während die aktuell weiterzugebenden Daten renormiert werden.</param>
        /// <param name="dataToSend">Tatsächlich weiterzugebende Daten</param>
        private void SendDatevObject(string apiPostCall, string processInitMessage, string processProgressMessage, object dataToSend)
        {
            try
            {
                _communicator.OnProcessInit(0, 2,"");
                _communicator.OnProcessProgress(1, processInitMessage);
                _communicator.ApiPost(1, processProgressMessage, apiPostCall, dataToSend);
                _communicator.OnProcessProgress(2, "");
                _communicator.OnProcessComplete();
            }
            catch
            {
                _communicator.OnProcessFailed();
                throw;
            }
        }

        #endregion

    }
}
